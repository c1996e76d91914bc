using System;
using System.Diagnostics;

namespace Quaribex.Update
{
    /// <summary>
    /// Immutable progress snapshot. Values are stored as given, so nothing checks that Current lies
    /// within Total or that Total is non-zero.
    /// </summary>
    class ProgressEventArgs : EventArgs
    {
        private int _Current;
        private int _Total;
        private Action _Action;
        private string _FileName;

        //Constructor
        public ProgressEventArgs(int current, int total, Action action, string fileName)
        {
            _Current = current;
            _Total = total;
            _Action = action;
            _FileName = fileName;
            // Every event built writes one trace line: action, file name, then current/total.
            Trace.WriteLine(GetType().Name + ": " + string.Format("{0} {1} {2}/{3}", _Action, _FileName, _Current, _Total));
        }//end of constructor

        //Current is readonly
        public int Current
        {
            get
            {
                return _Current;
            }
        }//end of Current

        //Total is readonly
        public int Total
        {
            get
            {
                return _Total;
            }
        }//end of Total

        //Action is readonly
        public Action Action
        {
            get
            {
                return _Action;
            }
        }//end of Action

        //FileName is readonly
        public string FileName
        {
            get
            {
                return _FileName;
            }
        }//end of FileName

    }//end of class ProgressEventArgs

}
