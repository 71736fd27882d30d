/*
 * Handler signature for events that carry a MultimediaElapsedEventArgs.
 */
namespace VallaDor
{
    public delegate void MultimediaElapsedEventHandler(object sender, MultimediaElapsedEventArgs e);
}
