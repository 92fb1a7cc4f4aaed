/*
 * Declares an empty class whose only member is a parameterless constructor that does nothing.
 */
namespace Garreria
{
    class FileTypeChecker
    {
        public FileTypeChecker()
        {
        }
    }
}
