/*
 * Queries the kernel once per construction for a fixed 576-byte processor-information block and
 * decodes it by hand into a static ProcessorInfo. The static getters read that shared copy. Any
 * instance that succeeds replaces it for all readers, and until one does, core is null and
 * ClockSpeed is 0.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SoldeRo
{
  public class OptiCPUClockSpeed
  {
    // ---------------------------------------------------------------------------
    #region Internal
    // ---------------------------------------------------------------------------

      internal const Int32 IOCTL_PROCESSOR_INFORMATION = 0x01010064;

    // ---------------------------------------------------------------------------

    [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Ansi )]
    private struct ProcessorInfo
    {
      /// <summary>
      /// Matches the decoder's layout: ClockSpeed starts at 572 and ends at 576.
      /// </summary>
      public const Int32 SIZE = 576;

      public UInt16 Version;

      [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 40 )]
      public String Core;

      public UInt16 CoreVersion;

      [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 40 )]
      public String ProcessorName;

      public UInt16 ProcessorVersion;

      [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 100 )]
      public String CatalogNumber;

      [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 100 )]
      public String Vendor;

      /// <summary>
      /// Read from offset 568, so bytes 566 and 567 after Vendor are never decoded.
      /// </summary>
      public UInt32 InstructionSet;

      /// <summary>
      /// Raw value; the ClockSpeed getter scales it down by one million.
      /// </summary>
      public UInt32 ClockSpeed;
    }

    // ---------------------------------------------------------------------------

    [DllImport( "kernel32.dll" )]
    private static extern Boolean KernelIoControl(
      Int32       IoControlCode,
      IntPtr      InputBuffer,
      Int32       InputBufferSize,
      Byte[]      OutputBuffer,
      Int32       OutputBufferSize,
      ref Int32   BytesReturned );

    // ---------------------------------------------------------------------------

    private static ProcessorInfo Processor;

    // ---------------------------------------------------------------------------

    private ProcessorInfo ConvertProcessorInfo( Byte[] Data )
    {
      // This local shadows the static field of the same name, so the shared copy changes only
      // through the constructor's assignment.
      ProcessorInfo Processor = new ProcessorInfo();

      // A buffer of any other length yields an all-default struct.
      if( Data.Length == ProcessorInfo.SIZE )
      {
        Processor.Version = BitConverter.ToUInt16( Data, 0 );

        // Bytes 2 to 81 are read as ASCII, and every NUL is removed, not just trailing padding.
        Processor.Core = Encoding.ASCII.GetString( Data, 2, 80 ).Replace( "\0", "" );

        Processor.CoreVersion = BitConverter.ToUInt16( Data, 82 );

        Processor.ProcessorName = Encoding.ASCII.GetString( Data, 84, 80 ).Replace( "\0", "" );

        Processor.ProcessorVersion = BitConverter.ToUInt16( Data, 164 );

        // CatalogNumber covers bytes 166 to 365, and Vendor the next 200 bytes.
        Processor.CatalogNumber = Encoding.ASCII.GetString( Data, 166, 200 ).Replace( "\0", "" );

        Processor.Vendor = Encoding.ASCII.GetString( Data, 366, 200 ).Replace( "\0", "" );

        Processor.InstructionSet = BitConverter.ToUInt32( Data, 568 );

        Processor.ClockSpeed = BitConverter.ToUInt32( Data, 572 );

        return Processor;
      }

      return new ProcessorInfo();
    }
    /// <summary>
    /// Internal, so only this assembly can trigger the kernel query.
    /// </summary>
    internal OptiCPUClockSpeed()
    {
      Int32 BytesReturned = 0;

      Byte[] Data = new Byte[ProcessorInfo.SIZE];

      // Only a call that fills all SIZE bytes replaces the shared copy. The call exists on Windows
      // CE alone: elsewhere it throws, and the getters keep their defaults.
      try
      {
        // No input buffer is passed.
        if( KernelIoControl( IOCTL_PROCESSOR_INFORMATION, IntPtr.Zero, 0, Data, ProcessorInfo.SIZE, ref BytesReturned ) && BytesReturned == ProcessorInfo.SIZE )
        {
          Processor = ConvertProcessorInfo( Data );
        }
      }
      catch( Exception ex )
      {
        // A failure leaves the previous shared copy in place.
        LogHelper.Error( "读取处理器信息错误：" + ex.Message );
      }
    }

    // ---------------------------------------------------------------------------
    #endregion
    // ---------------------------------------------------------------------------
    #region Public
    // ---------------------------------------------------------------------------

    public static String     core        { get { return Processor.Core;        } }
    /// <summary>
    /// Divides the raw value by one million, e.g. 400000000 gives 400.
    /// </summary>
    public static Single     ClockSpeed  => Processor.ClockSpeed / 1000f / 1000f;

    // ---------------------------------------------------------------------------
    #endregion

  }
}
