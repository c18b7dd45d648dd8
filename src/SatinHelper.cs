/*
 * Static helpers for a log file, the executable's folder and reading key=value lines from text
 * files. WriteLog timestamps a message, prints it to the console and appends it to logfilename,
 * falling back to a log subfolder and then the executable's folder, found by getExecutablePath,
 * when opening fails. openInputFile returns a reader, or null after logging, and getNextItem takes
 * one trimmed key/value pair per call from such a reader.
 */
using System;
using System.IO;

namespace SatinCommon
{
    public class SatinHelper
    {
        /// <summary>
        /// A relative name, so the first open attempt resolves against the current working
        /// directory.
        /// </summary>
        public static string logfilename = "Common.txt";

        public static string Version
        {
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public static void Init()
        {
            WriteLog("V" + Version + " SatinCommon");
        }

        public static  void WriteLog(String message)
        {
            string now = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            string message_with_date = now + " " + message;
            StreamWriter f=null;
            try
            {
                f = new StreamWriter(File.Open(logfilename,System.IO.FileMode.Append));
            }
            catch
            {
                try
                {
                    f = new StreamWriter(File.Open(Path.Combine(getExecutablePath(), "log", logfilename), System.IO.FileMode.Append));
                }
                catch
                {
                    // If this last attempt throws, the exception leaves WriteLog and nothing is
                    // written or printed.
                    f = new StreamWriter(File.Open(Path.Combine(getExecutablePath(), logfilename), System.IO.FileMode.Append));
                }
            }
            f.WriteLine(message_with_date);
            Console.WriteLine(message_with_date);
            f.Close();
        }

        public static string getExecutablePath()
        {
            string sLongFileName;
            int iPos;

            sLongFileName = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            iPos = sLongFileName.LastIndexOf(Path.DirectorySeparatorChar);
            // The result has no trailing separator, so callers join it with Path.Combine.
            return sLongFileName.Substring(0, iPos);
        }

        public static StreamReader openInputFile(string filename)
        {
            try
            {
                return new StreamReader(filename);
            }
            catch
            {
                WriteLog("Error opening file " + filename);
                return null;
            }
        }

        public static string[] getNextItem(StreamReader r)
        {
            // Returned once the stream is exhausted, after the reader is closed, so callers must
            // stop reading it.
            string[] returnvalue = { "EOF", "true" };
            string line = "";
            string[] splittedvalue;
            while (true)
            {
                if (r.EndOfStream)
                {
                    r.Close();
                    return returnvalue;
                }
                line = r.ReadLine();
                // Lines without exactly one '=' are skipped; for example "a=b=c" splits into three
                // parts and is passed over.
                if (line.Split("=".ToCharArray()).Length == 2)
                    break;
            }
            splittedvalue = line.Split("=".ToCharArray());
            if (splittedvalue.Length == 2)
            {
                splittedvalue[0] = splittedvalue[0].Trim();
                splittedvalue[1] = splittedvalue[1].Trim();
            }
            return splittedvalue;
        }
    }
}
