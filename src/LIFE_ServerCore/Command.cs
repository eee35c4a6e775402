using System;

namespace LIFE
{
	/// <summary>
	/// A command defines the current state of the current future
	/// </summary>
	/// <remarks>Command classes are the equivilant of Java RMI byte code on the server that
	/// allows an fast chain of messages to known methods loaded, i.e. unlike the Java implementation.
	/// obviously, this operates across VM boundaries.</remarks>
	public class Command
	{

		/// <summary>
		/// Define the state of the command--what is it?
		/// </summary>
		public enum CommandType
		{
			/// <summary>
			/// The engine wraps each line a client typed as Raw before handing it to a persona.
			/// </summary>
			Raw, Verb, Shout, Say, Destroy, Preparse
		};

		/// <summary>
		/// Indicates the state of the current command.
		/// </summary>
		public CommandType Type;

		/// <summary>
		/// The string data associated with a command
		/// </summary>
		public string Data;

		/// <summary>
		/// A variable placeholder for a verb command, if parsed
		/// </summary>
		public string Verb;

		/// <summary>
		/// Constructor for a command, to which one must pass type and operand
		/// to parse by parse.
		/// </summary>
		/// <param name="newType">The type of command to operate with</param>
		/// <param name="newData">The data to operate on</param>
		public Command(CommandType newType, string newData)
		{
			// Verb is not set here and stays null until something assigns it.
			Type = newType;
			Data = newData;
		}

	}
}
