/*
 * Abstracts file access by name under a root path: text readers and writers, plus move, existence
 * check and delete.
 */
using System.IO;

namespace RALVALOR.Core.Persistence
{
    public interface IFileSystem
    {
        string RootPath { get; }
        TextReader Reader(string fileName);
        TextWriter Writer(string fileName);
        void Move(string sourceFileName, string destFileName);
        bool Exists(string fileName);
        void Delete(string fileName);
    }
}
