// Stand-in for the Windows Script Host COM interop (IWshRuntimeLibrary), which cannot be
// generated here: the shortcut interface with the members the start-up shortcut code uses,
// declared as the COM dispatch interface it stands for, so the object WScript.Shell returns
// casts to it and its calls reach that object by dispatch id.
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    [ComImport]
    [Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWshShortcut
    {
        [DispId(1005)]
        string TargetPath { get; set; }
        [DispId(1007)]
        string WorkingDirectory { get; set; }
        [DispId(1006)]
        int WindowStyle { get; set; }
        [DispId(1001)]
        string Description { get; set; }
        [DispId(1003)]
        string IconLocation { get; set; }
        [DispId(2001)]
        void Save();
    }
}
