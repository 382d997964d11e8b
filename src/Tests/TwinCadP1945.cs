/*
 * Runs the command-line converter in-process over four fixed event-configuration files, in both
 * directions. The REALVICE pair turns each XML file in one folder into a CSV in another with
 * direction "vice", and the REALVERS pair turns CSV files back into XML with direction "vers".
 * Each argument list, switch then value, is passed to CLIDispatcher.I.Full.
 */
using Telvinia.Data.Base;
using Telvinia.TE.DataSource.CVMore;
using System.Collections.Generic;

namespace Tests
{
    class TwinCadP1945
    {
        private static void twincadalarmREALVICE(string fileName)
        {
            // The folder strings end in a backslash, so the file name and extension are simply
            // appended.
            var inFolder = @"C:\Users\user01\Desktop\1945\02 fromApp\EventConfig\Event Configuration.xml Files\";
            var outFolder = @"C:\Users\user01\Desktop\1945\03 toTE\EventConfig\Event Configuration.xml Files\";
            var args = new List<string> { "convert", "-infile", $"{inFolder}{fileName}.xml", "-otfile", $"{outFolder}{fileName}.csv", "-format", FmtEnum.tc3alarm.ToString()
                , "-direction", "vice" };
            CLIDispatcher.I.Full(args);
        }

        private static void twincadalarmREALVERS(string fileName)
        {
            var inFolder = @"C:\Users\user01\Desktop\1945\04 from TE\EventConfig\Event Configuration.xml Files\";
            var outFolder = @"C:\Users\user01\Desktop\1945\05 toApp\EventConfig\Event Configuration.xml Files\";
            var args = new List<string> { "convert", "-infile", $"{inFolder}{fileName}.csv", "-otfile",
                $"{outFolder}{fileName}.xml", "-format", FmtEnum.tc3alarm.ToString(), "-direction", "vers" };
            CLIDispatcher.I.Full(args);
        }

        public static void twincadalarmREALVICE()
        {
            twincadalarmREALVICE("Alarms Cylinders");
            twincadalarmREALVICE("Alarms");
            twincadalarmREALVICE("Infos");
            twincadalarmREALVICE("Warnings");
        }
        public static void twincadalarmREALVERS()
        {
            twincadalarmREALVERS("Alarms Cylinders");
            twincadalarmREALVERS("Alarms");
            twincadalarmREALVERS("Infos");
            twincadalarmREALVERS("Warnings");
        }
    }
}
