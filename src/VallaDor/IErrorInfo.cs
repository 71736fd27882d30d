/*
 * Contract for objects that can describe their error as readable text.
 */
namespace VallaDor
{
    interface IErrorInfo
    {
        string GetErrorMessage ();
    }
}
