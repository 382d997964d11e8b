using Telvinia.Data.Base;
using Telvinia.TE.DataSource.CVMore;
using System.Collections.Generic;

namespace Tests
{
    class TwinCadP1945
    {
        private static void twincadalarmREALVICE(string fn1)
        {
            var froot1 = @"C:\Users\user01\Desktop\1945\02 fromApp\EventConfig\Event Configuration.xml Files\";
            var froot2 = @"C:\Users\user01\Desktop\1945\03 toTE\EventConfig\Event Configuration.xml Files\";
            var x = new List<string> { "convert", "-infile", $"{froot1}{fn1}.xml", "-otfile", $"{froot2}{fn1}.csv", "-format", FmtEnum.tc3alarm.ToString()
                , "-direction", "vice" };
            CLIDispatcher.I.Full(x);
        }

        private static void twincadalarmREALVERS(string fn1)
        {
            var froot1 = @"C:\Users\user01\Desktop\1945\04 from TE\EventConfig\Event Configuration.xml Files\";
            var froot2 = @"C:\Users\user01\Desktop\1945\05 toApp\EventConfig\Event Configuration.xml Files\";
            var x = new List<string> { "convert", "-infile", $"{froot1}{fn1}.csv", "-otfile",
                $"{froot2}{fn1}.xml", "-format", FmtEnum.tc3alarm.ToString(), "-direction", "vers" };
            CLIDispatcher.I.Full(x);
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
