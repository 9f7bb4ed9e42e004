// Stand-in for the maker's national-language support, Agilent.BELDEREX.Nls:
// an exception that carries a user message, and a table of messages by key.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Agilent.BELDEREX.Nls
{
	/// <summary>An exception made without a message shows the text keyed by its type ("Namespace.Type.NlsMessage").</summary>
	[Serializable]
	public class NlsException : Exception
	{
		private readonly bool messageByType;

		public NlsException()
		{
			messageByType = true;
		}

		public override string Message
		{
			get { return messageByType ? new NlsMessage(GetType().FullName + "." + typeof(NlsMessage).Name).Value : base.Message; }
		}

		public NlsException(string message) : base(message)
		{
		}

		public NlsException(NlsException e) : base(e.Message, e)
		{
		}

		protected NlsException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	/// <summary>The text of a message, looked up by its key; an unknown key is its own text.</summary>
	public class NlsMessage
	{
		private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
		{
			{ "Agilent.BELDEREX.Scripting.Operation.ForceToPaste.NlsMessage",
				"The statements do not fit at this place of the program. Paste them anyway?" },
			{ "Agilent.BELDEREX.Scripting.Operation.PauseDialogMessage.NlsMessage",
				"The program pauses after the current statement. Press OK to abort it now." },
			{ "Agilent.BELDEREX.Scripting.Operation.LiteralValueOnlyException.NlsMessage",
				"Only a value can be entered here, not an expression." },
		};

		private readonly string key;

		public NlsMessage(string key)
		{
			this.key = key;
		}

		public string Value
		{
			get
			{
				string text;
				return texts.TryGetValue(key, out text) ? text : key;
			}
		}
	}
}
