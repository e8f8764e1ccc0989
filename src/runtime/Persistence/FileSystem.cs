/*
 * Resolves each file name against one root folder with Path.Combine before any file operation. The
 * constructor creates that folder and any missing parents, so it exists before the first access.
 */
using System.IO;

namespace RALVALOR.Core.Persistence
{
    public class FileSystem : IFileSystem
    {
        public FileSystem(string rootPath)
        {
            RootPath = rootPath;
            System.IO.Directory.CreateDirectory(rootPath);
        }

        public string RootPath { get; }

        public TextReader Reader(string fileName) => new StreamReader(PathOf(fileName));

        public TextWriter Writer(string fileName) => new StreamWriter(PathOf(fileName));

        /// <summary>
        /// The true argument overwrites an existing destination, so a file can be moved over an
        /// older one.
        /// </summary>
        public void Move(string sourceFileName, string destFileName) =>
            File.Move(PathOf(sourceFileName), PathOf(destFileName), true);

        public bool Exists(string fileName) => File.Exists(PathOf(fileName));

        public void Delete(string fileName) => File.Delete(PathOf(fileName));

        private string PathOf(string fileName) => Path.Combine(RootPath, fileName);
    }
}
