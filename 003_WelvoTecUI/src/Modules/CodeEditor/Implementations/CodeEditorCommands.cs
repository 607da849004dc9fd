/*
 * Provides the code editor's three document commands: open a file for a document, copy its path,
 * and show it in the file manager. All three are enabled only for symbol documents, and each
 * execute handler does nothing for any other document. The path to copy or show is the source's
 * file name, with the identity name as the fallback. When both are missing, an information message
 * is shown instead. Opening a file lets the user pick one and loads it against the document
 * identity. It then records a path mapping and replaces the document's source.
 */
using System.Windows.Input;

using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeEditorCommands : ICodeEditorCommands
{
    private readonly IFileManagerService fileManagerService;
    private readonly IMessageBoxService messageBoxService;
    private readonly IFilePickerService filePickerService;
    private readonly ICodePathService codePathService;
    private readonly ICodeLoaderService codeLoaderService;
    private readonly ISymbolCodeSourceService symbolCodeSourceService;

    public CodeEditorCommands(
        IFileManagerService fileManagerService,
        IMessageBoxService messageBoxService,
        IFilePickerService filePickerService,
        ICodePathService codePathService,
        ICodeLoaderService codeLoaderService,
        ISymbolCodeSourceService symbolCodeSourceService)
    {
        this.fileManagerService = fileManagerService ?? throw new ArgumentNullException(nameof(fileManagerService));
        this.messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));
        this.filePickerService = filePickerService ?? throw new ArgumentNullException(nameof(filePickerService));
        this.codePathService = codePathService ?? throw new ArgumentNullException(nameof(codePathService));
        this.codeLoaderService = codeLoaderService ?? throw new ArgumentNullException(nameof(codeLoaderService));
        this.symbolCodeSourceService = symbolCodeSourceService ?? throw new ArgumentNullException(nameof(symbolCodeSourceService));

        // Each command is typed on ICodeDocument and pairs an async execute handler with a
        // predicate that checks the document's type.
        OpenFile = CommandHelper.CreateCommand<ICodeDocument>(ExecuteOpenFileAsync, CanOpenFile);
        CopyFullPath = CommandHelper.CreateCommand<ICodeDocument>(ExecuteCopyFullPathAsync, CanCopyFullPath);
        OpenContainingFolder = CommandHelper.CreateCommand<ICodeDocument>(ExecuteOpenContainingFolderAsync, CanOpenContainingFolder);
    }

    public ICommand OpenFile
    {
        get;
    }

    public ICommand CopyFullPath
    {
        get;
    }

    public ICommand OpenContainingFolder
    {
        get;
    }

    private bool CanOpenFile(ICodeDocument? document)
    {
        return document is ISymbolCodeDocument;
    }

    private bool CanCopyFullPath(ICodeDocument? document)
    {
        return document is ISymbolCodeDocument;
    }

    private bool CanOpenContainingFolder(ICodeDocument? document)
    {
        return document is ISymbolCodeDocument;
    }

    private async Task ExecuteOpenFileAsync(ICodeDocument? document)
    {
        if (document is not ISymbolCodeDocument symbolDocument)
        {
            return;
        }

        // The picker starts at the currently known file or at the identity name. A null result
        // means the user cancelled, and nothing changes.
        string? filePath = await filePickerService.SelectExistingFileAsync(
            initialFilePath: symbolDocument.Source?.FileName ?? symbolDocument.Identity.Name);

        if (filePath is null)
        {
            return;
        }

        // Loading comes before the mapping and the source update, so a file that fails to load
        // (null result) leaves both the mappings and the current source untouched.
        CodeLoaderResult? result = await codeLoaderService.TryLoadCodeFileAsync(symbolDocument.Identity, filePath);

        if (result is null)
        {
            return;
        }

        // Add the user-selected path as a mapping for future lookups
        if (!string.IsNullOrEmpty(symbolDocument.Identity.Name))
        {
            codePathService.AddPathMapping(symbolDocument.Identity.Name, filePath);
        }

        // Update source
        symbolDocument.Source = symbolCodeSourceService.CreateFileSource(result.FileName, result.FileContent, result.MatchStatus);
    }

    private async Task ExecuteCopyFullPathAsync(ICodeDocument? document)
    {
        if (document is ISymbolCodeDocument symbolDocument)
        {
            // The source's file name is used first. The identity name is used when there is no
            // source or the source's file name is null.
            string? filePath = symbolDocument.Source?.FileName ?? symbolDocument.Identity.Name;

            if (filePath is not null)
            {
                // The text goes straight to the WPF clipboard, which has to be accessed from an
                // STA thread such as the UI thread.
                System.Windows.Clipboard.SetText(filePath);
            }
            else
            {
                await messageBoxService.ShowInfoAsync(Strings.DocumentHasNoFileErrorMessage);
            }
        }
    }

    private async Task ExecuteOpenContainingFolderAsync(ICodeDocument? document)
    {
        if (document is ISymbolCodeDocument symbolDocument)
        {
            string? filePath = symbolDocument.Source?.FileName ?? symbolDocument.Identity.Name;

            if (filePath is not null)
            {
                await fileManagerService.SelectFileAsync(filePath, true);
            }
            else
            {
                await messageBoxService.ShowInfoAsync(Strings.DocumentHasNoFileErrorMessage);
            }
        }
    }
}
