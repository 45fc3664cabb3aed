using System;
using DevExpress.UserSkins;

namespace DXSample.Example
{
    /// <summary>
    /// Reads the custom skin's metadata and prints it.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            string[] info = new SkinUI().SkinInfo1;
            Console.WriteLine("Skin: " + info[0]);
            Console.WriteLine("Description: " + info[1]);
        }
    }
}
