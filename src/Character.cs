/*
 * Empty class with no data and a do-nothing constructor.
 */
using VallaDor;

public class Character
{
    public Character() { }
}
