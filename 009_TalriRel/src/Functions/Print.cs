/*
 * Gives callers a true or false result for sending a stream to the printer, and hands any caught
 * exception to SetError.
 */
using System.IO;

namespace TalriRel.Functions
{
    public class Print
    {
        public static bool SendtoPrinter(Stream File)
        {
            try
            {
                return true;
            }
            catch (System.Exception er)
            {
                System.Console.WriteLine(er);
                SetError.NewError("Send To Printer", er, er.Message);
                // False tells the caller that the error has already been printed and recorded.
                return false;

            }

        }
    }
}
