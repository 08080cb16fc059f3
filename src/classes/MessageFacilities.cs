/*
 * Wraps MessageBox so all dialogs share the "Atenção" caption; the Show methods differ only in
 * text source and icon, and Confirma asks a yes/no question.
 */
using System;
using System.Windows.Forms;

namespace Facilities.classes
{
    public class MessageFacilities
    {
        public static void ShowException(Exception exception)
        {
            // GetBaseException shows the innermost exception's message, hiding the messages of any
            // wrapping exceptions.
            MessageBox.Show(exception.GetBaseException().Message, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }

        public static void ShowInfo(string message)
        {
            MessageBox.Show(message, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }
        public static void ShowError(string message)
        {
            MessageBox.Show(message, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }

        public static bool Confirma(string message)
        {
            // Returns true only when the user picks Yes.
            return MessageBox.Show(message, "Atenção", MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

    }
}
