// Stand-in for the maker's file-format submission service (its server cannot be had): submissions wait in a local outbox folder.
using System;
using System.IO;
using System.Windows.Forms;
using Cyotek.Windows.Forms;

namespace Cyotek.ApplicationServices
{
  public static class FileFormatSubmission
  {
    public static string OutboxPath => Path.Combine(ApplicationEnvironment.UserSettingsFolder, "Outbox");

    /// <summary>Keeps a copy of the file and the note in a folder of their own in the outbox, and tells the user where.</summary>
    public static void Submit(string fileName, string note)
    {
      string folder = Path.Combine(OutboxPath, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff"));

      Directory.CreateDirectory(folder);
      File.Copy(fileName, Path.Combine(folder, Path.GetFileName(fileName)));
      File.WriteAllText(Path.Combine(folder, "note.txt"), note);
      MessageWindow.Show(TranslationProvider.TranslateFormat("SubmissionSaved", folder), TranslationProvider.Translate("Submit file format"), MessageBoxIcon.Information);
    }
  }
}
