/*
 * Clear deletes this executable's start-up shortcut if one exists.
 */
namespace SpeedDial.Shell
{
    public class Deinitializer
    {
        public static void Clear()
        {
            Enviroment.RemoveMivaTroFromStartUp();
        }


    }
}
