// Stand-in for the Windows Script Host COM interop (IWshRuntimeLibrary), which cannot be
// generated here: the shortcut interface with the members the start-up shortcut code uses.
namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        int WindowStyle { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        void Save();
    }
}
