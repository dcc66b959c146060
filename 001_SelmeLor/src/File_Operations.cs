using System.IO;

namespace SelmeLor
{
    /// <summary>
    /// File helpers of the tool.
    /// </summary>
    public class File_Operations
    {
        /// <summary>
        /// Reads the whole text of a file.
        /// </summary>
        /// <param name="path"> The file to read.</param>
        /// <returns> The text of the file.</returns>
        public string Text_Read(string path)
        {
            return File.ReadAllText(path);
        }
    }
}
