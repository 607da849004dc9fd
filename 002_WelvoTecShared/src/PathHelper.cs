/*
 * Wraps System.IO.Path for resolving, normalizing, comparing and nesting paths and for cleaning
 * file names. Comparisons ignore case. Cleanup strips the platform's invalid characters with a
 * compiled regex, then collapses whitespace.
 */
using System.Text.RegularExpressions;

namespace WelvoTec.Shared;

public static partial class PathHelper
{
    private static readonly Regex invalidFileNameCharsRegex = CreateInvalidFileNameCharsRegex();
    /// <summary>
    /// IsSubPath uses this to spot relative paths that climb above the base, such as "../x".
    /// </summary>
    private static readonly string parentDirectoryPath = ".." + Path.DirectorySeparatorChar;

    public static string GetApplicationRelativeFullPath(string path)
    {
        ArgumentNullException.ThrowIfNull(path);

        return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
    }

    public static string NormalizeDirectoryPath(string path)
    {
        ArgumentNullException.ThrowIfNull(path);

        // Appending the separator keeps a trailing slash after GetFullPath, so "/a/b" becomes
        // "/a/b/".
        if (!Path.EndsInDirectorySeparator(path))
        {
            path += Path.DirectorySeparatorChar;
        }
        return Path.GetFullPath(path);
    }

    public static string NormalizeFilePath(string path)
    {
        ArgumentNullException.ThrowIfNull(path);

        return Path.GetFullPath(path);
    }

    public static bool IsPathTooLong(string path)
    {
        ArgumentNullException.ThrowIfNull(path);

        try
        {
            // Only PathTooLongException counts; other exceptions from GetFullPath reach the
            // caller.
            Path.GetFullPath(path);
            return false;
        }
        catch (PathTooLongException)
        {
            return true;
        }
    }

    public static string FormatFileName(string fileName)
    {
        ArgumentNullException.ThrowIfNull(fileName);

        fileName = RemoveInvalidFileNameChars(fileName);

        // Cosmetic improvement to format "a - b" as "a-b".
        fileName = WhiteSpacesAroundHyphensRegex().Replace(fileName, "-");

        return fileName;
    }

    public static string RemoveInvalidFileNameChars(string fileName)
    {
        ArgumentNullException.ThrowIfNull(fileName);

        fileName = invalidFileNameCharsRegex.Replace(fileName, string.Empty);
        // Runs after removal, so gaps left by deleted characters shrink too; "a   b" becomes "a
        // b".
        fileName = WhiteSpaceSequenceRegex().Replace(fileName, " ");
        fileName = fileName.Trim();
        return fileName;
    }

    private static Regex CreateInvalidFileNameCharsRegex()
    {
        // Escaping makes each invalid character, such as a backslash, match literally inside the
        // character class.
        var invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
        return new("[" + invalidChars + "]+", RegexOptions.Compiled);
    }

    [GeneratedRegex(@"\s+")]
    private static partial Regex WhiteSpaceSequenceRegex();

    [GeneratedRegex(@"\s+-\s+")]
    private static partial Regex WhiteSpacesAroundHyphensRegex();

    public static bool PathEquals(string? path1, string? path2)
    {
        // Catches identical strings and two nulls before any path resolution.
        if (string.Equals(path1, path2, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        if (string.IsNullOrWhiteSpace(path1) || string.IsNullOrWhiteSpace(path2))
        {
            return false;
        }

        try
        {
            // Resolves relative parts against the current directory, so "a/../b" and "b" compare
            // equal. Any failure gives false.
            var fullPath1 = Path.GetFullPath(path1);
            var fullPath2 = Path.GetFullPath(path2);
            return string.Equals(fullPath1, fullPath2, StringComparison.OrdinalIgnoreCase);
        }
        catch
        {
            // Ignore.
        }
        return false;
    }

    public static bool IsSubPath(string basePath, string subPath)
    {
        ArgumentException.ThrowIfNullOrEmpty(basePath);
        ArgumentException.ThrowIfNullOrEmpty(subPath);

        // Base /a with sub /a/b gives "b", which is true. Sub /c gives "../c", which is false. On
        // Windows, a different drive gives a rooted path, which is false.
        var relativePath = Path.GetRelativePath(basePath, subPath);
        return relativePath != ".." && !relativePath.StartsWith(parentDirectoryPath, StringComparison.Ordinal)
            && !Path.IsPathRooted(relativePath);
    }
}
