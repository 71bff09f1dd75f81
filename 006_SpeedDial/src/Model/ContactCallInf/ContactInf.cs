using System.Xml.Serialization;

#if PocketPC
using Microsoft.WindowsCE.Forms;
using OpenNETCF.WindowsCE;
#endif


using SpeedDial.DataValue;
using SpeedDial.Model.ShellCallInf;
using SpeedDial.Shell.DataValue;


namespace SpeedDial.Model.ContactCallInf
{
}
