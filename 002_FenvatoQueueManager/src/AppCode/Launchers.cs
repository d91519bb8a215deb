/*
 * Declares an empty Launchers class in the Fenvato.AppCode namespace.
 */
using System.Windows.Forms;
using System.Net.Mail;

namespace Fenvato.AppCode
{
    class Launchers
    {
    }
}
