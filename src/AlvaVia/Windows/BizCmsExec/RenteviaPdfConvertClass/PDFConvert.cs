/*
 * Wraps the 32-bit Ghostscript DLL to render PDF files into image files. Convert builds a
 * Ghostscript command line from the public option fields and copies it into unmanaged ANSI
 * strings. It runs the command in a fresh interpreter instance with console output discarded. The
 * instance and the strings are freed whatever the outcome. GetRevision reads the library's version
 * block. Set the option fields before calling Convert.
 */
namespace AlvaVia.Windows.BizCmsExec.RenteviaPdfConvertClass
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Renders a PDF into images through the Ghostscript library (gsdll32.dll). With
    /// OutputToMultipleFile an output of "pdf.jpg" gives pdf1.jpg, pdf2.jpg ... one per page.
    /// </summary>
    public class PDFConvert
    {
        [DllImport("gsdll32.dll", EntryPoint = "gsapi_revision")]
        private static extern int gsapi_revision(ref GS_Revision pr, int len);

        [DllImport("gsdll32.dll", EntryPoint = "gsapi_new_instance")]
        private static extern int gsapi_new_instance(out IntPtr pinstance, IntPtr caller_handle);

        [DllImport("gsdll32.dll", EntryPoint = "gsapi_set_stdio")]
        private static extern int gsapi_set_stdio(IntPtr instance, StdioCallBack stdin, StdioCallBack stdout, StdioCallBack stderr);

        [DllImport("gsdll32.dll", EntryPoint = "gsapi_init_with_args")]
        private static extern int gsapi_init_with_args(IntPtr instance, int argc, IntPtr[] argv);

        [DllImport("gsdll32.dll", EntryPoint = "gsapi_exit")]
        private static extern int gsapi_exit(IntPtr instance);

        [DllImport("gsdll32.dll", EntryPoint = "gsapi_delete_instance")]
        private static extern void gsapi_delete_instance(IntPtr instance);

        /// <summary>
        /// Passed as -dNumRenderingThreads.
        /// </summary>
        public int RenderingThreads = 1;
        public bool OutputToMultipleFile = false;
        public bool FitPage = false;
        /// <summary>
        /// Passed as -dJPEGQ.
        /// </summary>
        public int JPEGQuality = 75;
        /// <summary>
        /// Ghostscript device name, passed as -sDEVICE.
        /// </summary>
        public string OutputFormat = "jpeg";

        public GhostScriptRevision GetRevision()
        {
            GS_Revision revision = new GS_Revision();
            gsapi_revision(ref revision, Marshal.SizeOf(typeof(GS_Revision)));
            return new GhostScriptRevision
            {
                ProductInformation = Marshal.PtrToStringAnsi(revision.strProduct),
                CopyrightInformations = Marshal.PtrToStringAnsi(revision.strCopyright),
                intRevision = revision.intRevision,
                intRevisionDate = revision.intRevisionDate
            };
        }

        /// <summary>Renders every page of inputFile into outputFile; true when Ghostscript succeeds.</summary>
        public bool Convert(string inputFile, string outputFile)
        {
            // The native library takes the paths as the file system does (no Windows separators).
            inputFile = inputFile.Replace('\\', Path.DirectorySeparatorChar);
            outputFile = outputFile.Replace('\\', Path.DirectorySeparatorChar);
            if (OutputToMultipleFile)
            {
                // Inserts %d before the extension and keeps the directory, so Ghostscript writes
                // one numbered file per page.
                outputFile = Path.Combine(Path.GetDirectoryName(outputFile), Path.GetFileNameWithoutExtension(outputFile) + "%d" + Path.GetExtension(outputFile));
            }
            // The first entry fills argv[0], which Ghostscript skips as the program name. NOPAUSE
            // and BATCH let it run through all pages and exit without prompting, and -r96 fixes
            // the resolution at 96 dpi.
            List<string> args = new List<string> { "gs", "-dNOPAUSE", "-dBATCH", "-dSAFER", "-dQUIET", "-sDEVICE=" + OutputFormat,
                "-dJPEGQ=" + JPEGQuality, "-r96", "-dNumRenderingThreads=" + RenderingThreads, "-sOutputFile=" + outputFile };
            if (FitPage) args.Add("-dPDFFitPage");
            args.Add(inputFile);
            // Each argument is copied into unmanaged memory, and the outer finally frees every one
            // of them.
            IntPtr[] argv = args.ConvertAll(a => Marshal.StringToHGlobalAnsi(a)).ToArray();
            IntPtr instance;
            // Reports every byte as handled and discards it, which silences Ghostscript's stdin,
            // stdout and stderr.
            StdioCallBack quiet = (handle, text, count) => count;
            try
            {
                // A negative code means no instance was created, so there is nothing to delete.
                if (gsapi_new_instance(out instance, IntPtr.Zero) < 0) return false;
                try
                {
                    gsapi_set_stdio(instance, quiet, quiet, quiet);
                    int code = gsapi_init_with_args(instance, argv.Length, argv);
                    // gsapi_exit runs even when init failed; a negative code from either one makes
                    // Convert return false.
                    return gsapi_exit(instance) >= 0 && code >= 0;
                }
                finally
                {
                    // Runs after exit on every path that created an instance.
                    gsapi_delete_instance(instance);
                }
            }
            finally
            {
                foreach (IntPtr arg in argv) Marshal.FreeHGlobal(arg);
                // Keeps the callback delegate alive until the native calls are finished, so the
                // garbage collector cannot reclaim it while Ghostscript still holds it.
                GC.KeepAlive(quiet);
            }
        }
    }
}
