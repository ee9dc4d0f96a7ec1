// Stand-in for the host programs: creates a hosted entry class the way the host does and calls it.
// Each command is a class implementing ICommand in its own file under Commands/.
using System;
using System.Linq;

namespace Host
{
	public interface ICommand
	{
		string Name { get; }
		string Usage { get; }
		int Run(string[] args);
	}

	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			var commands = typeof(Program).Assembly.GetTypes()
				.Where(t => typeof(ICommand).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract)
				.Select(t => (ICommand)Activator.CreateInstance(t))
				.OrderBy(c => c.Name)
				.ToList();
			var command = args.Length > 0 ? commands.FirstOrDefault(c => c.Name == args[0]) : null;
			if (command == null)
			{
				Console.Error.WriteLine("usage: Host.exe <command> [args]");
				foreach (var c in commands)
					Console.Error.WriteLine("  " + c.Name + " " + c.Usage);
				return 2;
			}
			return command.Run(args.Skip(1).ToArray());
		}
	}
}
