/*
 * Calls jvautoup with four command-line arguments, the first and third parsed as integers, and
 * prints its result.
 */
namespace Example {
    using System;
    using JVAUTOUPLib;

    internal static class Program {
        private static void Main(string[] args) {
            jvautoup component = new jvautoup();
            Console.WriteLine(component.jvautoup(int.Parse(args[0]), args[1], int.Parse(args[2]), args[3]));
        }
    }
}
