// Stand-in for the devices that are not here: the sensor board and the optical chopper. Each runs
// at the far end of a serial line (one end of a socat pty pair, opened here as a plain file) and
// answers its protocol as the program's drivers expect it.
//   mono BoardStandIn.exe arran <pty> [devices] [board type, hex]
//                                                  the sensor board (PYDK_Asic_Arran_v01's protocol);
//                                                  4 devices and the evaluation board (77) unless given
//   mono BoardStandIn.exe chopper <pty>            the optical chopper
//   mono BoardStandIn.exe scope <pty>              a streaming scope board (PYDK_Scope_v01's protocol)
//   mono BoardStandIn.exe gas <pty>                a gas sensing board (PYDK_Gas_TO_v01's protocol)
//   mono BoardStandIn.exe titan <pty>              a measurement card (PYDK_Titan_v01's text commands)
//   mono BoardStandIn.exe plata <pty>              an ASIC data board (PYDK_Asic_Plata_v01's protocol)
using System;
using System.IO;

namespace BoardStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: BoardStandIn.exe arran|chopper|scope|gas|titan|plata <pty> [devices] [board type]");
                return 2;
            }
            // One stream reads and one writes, so frames can go out while a read waits.
            using (FileStream input = new FileStream(args[1], FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
            using (FileStream output = new FileStream(args[1], FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
            {
                switch (args[0])
                {
                    case "arran":
                        new ArranBoard(input, output, args.Length > 2 ? int.Parse(args[2]) : 4,
                                       args.Length > 3 ? Convert.ToByte(args[3], 16) : (byte)0x77).Run();
                        break;
                    case "chopper":
                        new Chopper(input, output).Run();
                        break;
                    case "scope":
                        new ScopeBoard(input, output).Run();
                        break;
                    case "gas":
                        new GasBoard(input, output).Run();
                        break;
                    case "titan":
                        new TitanCard(input, output).Run();
                        break;
                    case "plata":
                        new PlataBoard(input, output).Run();
                        break;
                    default:
                        Console.Error.WriteLine("unknown device " + args[0]);
                        return 2;
                }
            }
            return 0;
        }
    }
}
