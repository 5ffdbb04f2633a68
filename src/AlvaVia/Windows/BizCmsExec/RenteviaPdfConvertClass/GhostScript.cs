/*
 * Declares sequential-layout types for Ghostscript revision data: one holds raw string pointers,
 * one holds managed strings, plus a stdio callback delegate signature.
 */
namespace AlvaVia.Windows.BizCmsExec.RenteviaPdfConvertClass
{
  using System;
  using System.Runtime.InteropServices;
  [StructLayout(LayoutKind.Sequential)]
  internal struct GS_Revision
  {
    /// <summary>
    /// Pointer fields are not strings; reading them needs explicit marshaling.
    /// </summary>
    public IntPtr strProduct;
    public IntPtr strCopyright;
    public int intRevision;
    public int intRevisionDate;
  };

  [StructLayout(LayoutKind.Sequential)]
  public struct GhostScriptRevision
  {
    public String ProductInformation;
    public String CopyrightInformations;
    public int intRevision;
    public int intRevisionDate;
  };
  public delegate int StdioCallBack(IntPtr handle, IntPtr strptr, int count);

}
