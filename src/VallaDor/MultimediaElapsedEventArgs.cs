/*
 * Handler signature for events that carry a MultimediaElapsedEventArgs, and those event
 * arguments.
 */
namespace VallaDor
{
    public class MultimediaElapsedEventArgs : System.EventArgs
    {
    }

    public delegate void MultimediaElapsedEventHandler(object sender, MultimediaElapsedEventArgs e);
}
