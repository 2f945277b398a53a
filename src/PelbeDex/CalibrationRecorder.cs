using System;

using System.IO;

namespace PelbeDex
{
    /// <summary>
    /// Appends calibration records to a CSV file in the user's Documents folder, named by the
    /// minute it was created.
    /// </summary>
    class CalibrationRecorder
    {
        protected static String _FileName;

        protected static void CreateNewFilename()
        {
            String folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + OEM_Info.OEM.ProgramName + " calibration files";
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            // Example: 05-03-2024 14-07.csv; two files made in the same minute share a name.
            _FileName = folderPath + "\\" + DateTime.Now.ToString("dd-MM-yyyy HH-mm") + ".csv";
        }

        public static bool RecordOpened()
        {
            if (_FileName == null)
                return false;
            return true;
        }

        public static void SaveRecord(RalsaRo.GenericModbusDevice _device)
        {
            if (_FileName == null)
                CreateNewFilename();
            // An existing file is reused only if it already holds the current header line;
            // otherwise records go to a new file, which starts with the date, time and header.
            if (File.Exists(_FileName))
            {
                //Check version of File
                string[] lines = File.ReadAllLines(_FileName);
                bool versionMatches = false;
                string versionFirstLine = (String)_device.Command("GetCalHeader");
                foreach (string line in lines)
                {
                    if (String.Equals(line, versionFirstLine))
                    {
                        versionMatches = true;
                        break;
                    }
                }
                if (!versionMatches)
                {
                    CreateNewFilename();
                    // Made in the same minute, the new name is the mismatched file's: seconds part them.
                    if (File.Exists(_FileName))
                        _FileName = _FileName.Replace(".csv", DateTime.Now.ToString("-ss") + ".csv");
                }
            }
            if (!File.Exists(_FileName))
            {
                //this must be a new file
                File.AppendAllText(_FileName, "Date:," + DateTime.Now.ToString("dd-MM-yyyy") + Environment.NewLine);
                File.AppendAllText(_FileName, "Time:," + DateTime.Now.ToString("HH:mm") + Environment.NewLine);
                File.AppendAllText(_FileName, "," + Environment.NewLine);
                File.AppendAllText(_FileName, (String)_device.Command("GetCalHeader") + Environment.NewLine);
            }
            File.AppendAllText(_FileName, (String)_device.Command("GetCalRecord") + Environment.NewLine);
        }
    }
}
