/*
 * Shows the open-source notices dialog. Escape closes it, and ordinary hyperlinks open their URI
 * through the shell. License links read a text resource embedded in the assembly, write it to a
 * file in the temp folder, and start a process on that file.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Navigation;

using Jaldevo.App;
using Jaldevo.App.Windows;

namespace Jaldevo.Nvm.Dialogs
{
public partial class OpenSourceDialog : BaseWindow
{
  public OpenSourceDialog()
  {
    InitializeComponent();
  }

  private void WOpenSource_KeyDown(object sender, KeyEventArgs e)
  {
    if(e.Key == Key.Escape)
    {
      Close();
    }
  }

  private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
  {
    Process.Start(e.Uri.ToString());
    // Marking the event handled keeps the window from handling the navigation itself.
    e.Handled = true;
  }

  private void LicenseFile_RequestNavigate(object sender, RequestNavigateEventArgs e)
  {
    // The link's original string is used as the resource name, so it must match an embedded
    // resource name.
    string name = e.Uri.OriginalString;
    string licenseText = GetLicenseText(name);
    string fileName = Path.Combine(Path.GetTempPath(), name + EmbeddedStringTable.Lookup(25391));

    // Clicking the same link again overwrites the earlier temp file.
    File.WriteAllText(fileName, licenseText);
    Process.Start(EmbeddedStringTable.Lookup(25411) + fileName);

    e.Handled = true;
  }

  private string GetLicenseText(string resourceName)
  {
    // The resource name is the dialog namespace prefix plus the link's text.
    using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Jaldevo.Nvm.Dialogs." + resourceName);
    using var reader = new StreamReader(stream);
    return reader.ReadToEnd();
  }
}
}
