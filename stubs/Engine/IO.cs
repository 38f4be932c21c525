// Stand-in for the test engine's paths: a file path with value equality, and a folder path.
using System;
using System.IO;
using System.Text;

namespace nCrunch.Common.IO
{
    public sealed class FilePath : IEquatable<FilePath>
    {
        private FilePath(string absolutePath)
        {
            AbsolutePath = absolutePath;
        }

        public string AbsolutePath { get; }

        /// <summary>
        /// A relative path is taken against relativeTo, or against the current folder without it.
        /// </summary>
        public static FilePath FromAbsoluteOrRelativePath(string path, DirectoryPath relativeTo = null)
        {
            return new FilePath(relativeTo == null ? Path.GetFullPath(path) : Path.GetFullPath(path, relativeTo.AbsolutePath));
        }

        public bool Exists() => File.Exists(AbsolutePath);

        /// <summary>
        /// The whole content, or null when the file can't be read.
        /// </summary>
        public string ReadContentAsString(Encoding encoding)
        {
            try
            {
                return File.ReadAllText(AbsolutePath, encoding);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return null;
            }
        }

        public bool Equals(FilePath other) => other is not null && string.Equals(AbsolutePath, other.AbsolutePath, PathComparison);

        public override bool Equals(object obj) => Equals(obj as FilePath);

        public override int GetHashCode() => PathComparer.GetHashCode(AbsolutePath);

        public static bool operator ==(FilePath left, FilePath right) => left?.Equals(right) ?? right is null;

        public static bool operator !=(FilePath left, FilePath right) => !(left == right);

        public override string ToString() => AbsolutePath;

        private static StringComparison PathComparison => OperatingSystem.IsWindows() ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

        private static StringComparer PathComparer => OperatingSystem.IsWindows() ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
    }

    public sealed class DirectoryPath
    {
        private DirectoryPath(string absolutePath)
        {
            AbsolutePath = absolutePath;
        }

        public string AbsolutePath { get; }

        public static DirectoryPath FromAbsolutePath(string path) => new DirectoryPath(Path.GetFullPath(path));

        public FilePath GetFile(string name) => FilePath.FromAbsoluteOrRelativePath(name, this);
    }
}
