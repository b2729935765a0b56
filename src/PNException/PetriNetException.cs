/*
 * Base exception carrying a numeric error code, an optional message and a ContinuePossible flag. A
 * shared table of code descriptions is built once in the static constructor from the ErrorCodes
 * resource text, and InternalErrorMessage looks the current code up in it.
 */
using System;
using System.Collections.Generic;
using PetriNetBase.Properties;

namespace PetriNetBase.PNException
{
    public abstract class PetriNetException : Exception
    {
        public Int32 ErrorCode { get; set; }
        public String ErrorMessage { get; set; }

        public String InternalErrorMessage
        {
            get
            {
                String result;
                // A code missing from the table yields a fixed fallback text instead of an
                // exception.
                if (!errorCodes.TryGetValue(ErrorCode, out result))
                    result = "Unknown internal error message.";
                return result;
            }
        }

        public Boolean ContinuePossible { get; set; }

        private static Dictionary<int, string> errorCodes;

        static PetriNetException()
        {
            //Load the error code descriptions from the resource file

            errorCodes = new Dictionary<int, string>();

            // Each non-empty line is split at its first ';' only, so for "5;a;b" the code is 5 and
            // the text is "a;b"; lines without ';' are skipped.
            foreach (String line in Resources.ErrorCodes.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
            {
                String[] lineParts = line.Split(new char[] { ';' }, 2);
                if (lineParts.Length < 2)
                    continue;

                try
                {
                    Int32 errorCode = Int32.Parse(lineParts[0]);
                    // A non-numeric code or a repeated code throws here and is swallowed, so only
                    // the first entry for a code is kept.
                    errorCodes.Add(errorCode, lineParts[1]);
                }
                catch
                {
                }
            }
        }

        public PetriNetException(Int32 errorCode)
        {
            this.ErrorCode = errorCode;
            // Continuing stays off unless a caller sets ContinuePossible afterwards.
            this.ContinuePossible = false;
        }

        public PetriNetException(Int32 errorCode, String errorMsg)
        {
            this.ErrorCode = errorCode;
            this.ErrorMessage = errorMsg;
            this.ContinuePossible = false;
        }
    }
}
