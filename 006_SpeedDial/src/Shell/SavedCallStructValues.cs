using SpeedDial.DataValue;
using System.Xml.Serialization;
using SpeedDial.Model.ShellCallInf;


#if PocketPC
using Microsoft.WindowsCE.Forms;
using OpenNETCF.WindowsCE;
using OpenNETCF.Windows.Forms;
using SpeedDial.l10n;
#endif


namespace SpeedDial.Shell
{
}
