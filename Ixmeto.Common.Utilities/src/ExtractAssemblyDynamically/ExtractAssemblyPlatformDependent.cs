/*
 * Copies an embedded manifest resource from a given assembly to a file in an output directory, and
 * creates that directory if needed. ExtractLibrary checks the pointer size and calls Extract with
 * the same arguments in both the 64-bit and the 32-bit branch. Pointer size therefore only decides
 * whether anything is written at all. Extract builds the resource name from the namespace, an
 * optional folder path and the resource name. It writes the file only when the resource exists and
 * the target file does not.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security;

namespace Ixmeto.Common.Utilities.ExtractAssemblyDynamically
{
    public static class ExtractAssemblyPlatformDependent
    {
        public static void ExtractLibrary(string outputDirectory, string nameSpace, string internalFolderPath, string resourceName, Assembly callingAssembly)
        {
            // Checks if Environment is 64-bit.
            if (IntPtr.Size == 8) // 64-bit
            {
                Extract(nameSpace, outputDirectory, internalFolderPath, resourceName, callingAssembly);
            }
            else if (IntPtr.Size == 4) // 32-bit
            {
                Extract(nameSpace, outputDirectory, internalFolderPath, resourceName, callingAssembly);
            }
        }

        private static void Extract(string nameSpace, string outDirectory, string internalFolderPath, string resourceName, Assembly callingAssembly)
        {
            // Example: namespace "A.B", folder "Libs" and resource "x.dll" give "A.B.Libs.x.dll";
            // an empty folder gives "A.B.x.dll" without a doubled dot.
            var assemblyFullName = $"{nameSpace}.{(internalFolderPath == "" ? "" : internalFolderPath + ".")}{resourceName}";

            // Get Embedded FilePath
            using (var stream = callingAssembly.GetManifestResourceStream(assemblyFullName))
            {
                // A missing resource yields a null stream, and then nothing is written and no
                // error is raised.
                if (stream != null)
                {
                    using (var reader = new BinaryReader(stream))
                    {
                        // Create file to disk
                        try
                        {
                            if (!Directory.Exists(outDirectory))
                            {
                                Directory.CreateDirectory(outDirectory);
                            }

                            // An existing file is never overwritten; the path is joined with a
                            // backslash separator.
                            if (!File.Exists(outDirectory + "\\" + resourceName))
                            {
                                // CreateNew throws IOException if the file appears between the
                                // existence check and this call.
                                using (var outputStream = new FileStream(outDirectory + "\\" + resourceName, FileMode.CreateNew))
                                {
                                    using (var writer = new BinaryWriter(outputStream))
                                    {
                                        // Reads the whole resource in one call; the cast to int
                                        // limits it to int.MaxValue bytes.
                                        writer.Write(reader.ReadBytes((int)stream.Length));
                                    }
                                }
                            }
                        }
                        catch (IOException)
                        {
                            // These handlers rethrow unchanged, so IO, access and security errors
                            // reach the caller with their original stack.
                            throw;
                        }
                        catch (UnauthorizedAccessException)
                        {
                            throw;
                        }
                        catch (SecurityException)
                        {
                            throw;
                        }
                    }
                }
            }
        }
    }
}
