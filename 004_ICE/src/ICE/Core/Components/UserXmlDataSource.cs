/*
 * Gets user XML by running a COBOL program that writes to a fresh temp file, waiting for it to
 * exit, loading the file and then deleting it.
 */
using Ice.Core.Interfaces;
using System;
using System.IO;
using System.Xml.Linq;

namespace Ice.Core.Components
{
    /// <summary>
    /// Implementation of IUserXmlDataSource that retrieves user data by launching the cobol program cc/cuserfile.
    /// </summary>
    public class UserXmlDataSource : IUserXmlDataSource
    {
        private const string CobolUsersProgram = "cc\\cuserfile";
        private readonly ICobolProgramLauncher _cobolProgramLauncher;

        public UserXmlDataSource(ICobolProgramLauncher cobolProgramLauncher)
        {
            _cobolProgramLauncher = cobolProgramLauncher;
        }

        /// <summary>
        ///     get xml from program output
        /// </summary>
        public XDocument GetUserXml()
        {
            var xml = new XDocument();

            // GetTempFileName creates an empty file, so the program is handed a path that already
            // exists.
            string tempPath = Path.GetTempFileName();
            try
            {
                // WaitForExit blocks until the program ends, so the file is read only after the
                // program has finished writing it.
                _cobolProgramLauncher.RunProgram(CobolUsersProgram, tempPath).WaitForExit();
                xml = XDocument.Load(tempPath);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying the message, program and
                // temp path; the original is not attached as the inner exception.
                throw new Exception("Error Getting User XML (Program: " + CobolUsersProgram + ", Outfile: " + tempPath + " ) - " + ex.Message);
            }
            finally
            {
                // Runs on success and on failure, so the temp file is removed either way.
                File.Delete(tempPath);
            }
            return xml;
        }
    }
}
