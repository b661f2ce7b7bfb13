/*
 * Import source kinds; Vessel aliases FileSystem, both value 3.
 */
namespace Jaldevo.Nvm.Types
{
  public enum ImportMode
  {
    Folder,
    File,
    Excel,
    FileSystem,
    InMemory,
    Vessel = FileSystem,
  }
}
