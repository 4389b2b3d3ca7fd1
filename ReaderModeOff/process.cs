/*
 * Declares an empty class in the program's namespace, with no members.
 */
namespace ReaderModeOff
{
    class process
    {
    }
}
