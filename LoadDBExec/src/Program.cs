/*
 * Loads the file named by the first argument and exits the process with the loader's result code.
 */
using System;

namespace LoadDBExec
{
    class Program
    {
        

        static private Lorvolin.Bus.Asx.Logic.ASDBUpdate.ASDBUpdate db;

        static void Main(string[] args)
        {
            
            db = new Lorvolin.Bus.Asx.Logic.ASDBUpdate.ASDBUpdate();
            // With no arguments, args[0] throws IndexOutOfRangeException before any load starts.
            int result = db.LoadDBDataFile(args[0]);
            System.Environment.Exit(result);
        }
    }
}
