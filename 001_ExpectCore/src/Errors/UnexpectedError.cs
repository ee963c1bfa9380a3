/*
 * Error holding a text, taken from an exception's ToString or passed in directly, and printed
 * beneath an "Unexpected error" header line.
 */
namespace Expect.Core.Errors
{
	using System;

	public class UnexpectedError : NFitError
	{
		private string _errorContent;
		public string ErrorContent { get { return _errorContent; } private set { _errorContent = value; } }
		
		public UnexpectedError(Exception ex)
		{
			ErrorContent = ex.ToString();
		}

		public UnexpectedError(string content)
		{
			ErrorContent = content;
		}

		public override string ToString()
		{
			return "Unexpected error\r\n" + ErrorContent.ToString();
		}
	}
}
