// Stand-in for the host product's database loader (Lorvolin.Bus.Asx.Logic.ASDBUpdate), which can't be had.
// It keeps the one member LoadDBExec calls and does the work in its plainest form: the stand-in
// database is the file ASDB.dat in the working directory, replaced by the data file's bytes.
using System.IO;

namespace Lorvolin.Bus.Asx.Logic.ASDBUpdate
{
    public class ASDBUpdate
    {
        public const string DatabaseFile = "ASDB.dat";
        public const int Loaded = 0;
        public const int DataFileMissing = 1;
        public const int LoadFailed = 2;

        public int LoadDBDataFile(string dataFilePath)
        {
            if (!File.Exists(dataFilePath))
            {
                return DataFileMissing;
            }
            try
            {
                File.WriteAllBytes(DatabaseFile, File.ReadAllBytes(dataFilePath));
                return Loaded;
            }
            catch (IOException)
            {
                return LoadFailed;
            }
            catch (System.UnauthorizedAccessException)
            {
                return LoadFailed;
            }
        }
    }
}
