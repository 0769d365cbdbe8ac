// The wider pharmacy system's error log; it writes through 005 ClaimProcess's General.WriteError, which has the same shape.
using System;

namespace GARLADOR.BLL
{
    public class Errorlog
    {
        /// <summary>
        /// Appends the error to the day's file in the Error folder under the program's folder.
        /// </summary>
        public static void WriteError(string ClassFile, string FunctionName, string ErrorMessage, Exception EX)
        {
            new GARLADOR.ClaimProcess.General().WriteError(ClassFile, FunctionName, ErrorMessage, EX);
        }
    }
}
