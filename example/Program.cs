// The example: starts in Main_Menu, then runs the commands on standard input, one a line (see README).
using System;

Host.Start();
for (string line; (line = Console.ReadLine()) != null;) Host.Execute(line);
