/*
 * Appends each message as one line to a text file, opening and closing the file on every Write
 * call.
 */
using System.IO;
using System.Runtime.CompilerServices;

namespace ParcelFiller.ParcelFiller
{
    class Logger
    {
        string _fileName;
        public Logger(string fileName)
        { 
            _fileName = fileName;
        }

        public void Write(string message)
        {
            using (StreamWriter outputFile = File.AppendText(_fileName))
            {
                outputFile.WriteLine(message);
            }
        }
    }
}
