/*
 * Resolves source paths: it gives candidate paths for an original path and a comparer for paths,
 * and records mappings from original to actual paths.
 */
using System.Collections.Generic;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodePathService
{
    IEqualityComparer<string> PathComparer { get; }

    IEnumerable<string> GetPathCandidates(string originalPath);

    void AddPathMapping(string originalPath, string actualPath);
}
