namespace SpeedDial.Shell
{
}
