/*
 * Encoder fallback that turns each unencodable single character into U+FFFD, while an unencodable
 * surrogate pair gets no replacement.
 */
using System.Text;

namespace Prinemex.WebService.Impl.Encoding
{
    public class CustomEncoderFallback : EncoderFallback
    {
		public override int MaxCharCount
		{
			get { return 0; }
		}

		public override EncoderFallbackBuffer CreateFallbackBuffer()
		{
			return new CustomEncoderFallbackBuffer();
		}
	}

	public class CustomEncoderFallbackBuffer : EncoderFallbackBuffer
	{
		public const string UNICODE_REPLACEMENT_CHARACTER = "\uFFFD";
		public const char UNICODE_NULL_CHARACTER = '\0';

		private string charsToReturn;
		public override bool Fallback(char charUnknownHigh, char charUnknownLow, int index)
		{
			return false;
		}

		private int count = -1;
		private int index = -1;

		public override bool Fallback(char charUnknown, int index)
		{
			this.charsToReturn = UNICODE_REPLACEMENT_CHARACTER;

			this.count = 1;
			// Example: after this call charsToReturn has one character, count is 1 and index is 0;
			// GetNextChar then returns charsToReturn[0] and leaves count at 0 and index at -1.
			this.index = this.charsToReturn.Length - 1;

			return true;
		}

		public override char GetNextChar()
		{
			this.count--;

			if (this.count < 0)
			{
				// The null character tells the encoder that the buffer has nothing left.
				return UNICODE_NULL_CHARACTER;
			}
			
			this.index--;

			return this.charsToReturn[this.index + 1];
		}

		public override bool MovePrevious()
		{
			// After the one character has been read, index is -1, so MovePrevious steps back to
			// index 0 and count 1, and the character can be read again.
			if (this.charsToReturn != null && this.index < this.charsToReturn.Length - 1)
			{
				this.index++;
				this.count = this.index + 1;

				return true;
			}

			return false;
		}

		public override int Remaining
		{
			get
			{
				if (this.count >= 0)
				{
					return this.count;
				}

				return 0;
			}
		}

		public override void Reset()
		{
			this.count = -1;
			this.index = -1;
			this.charsToReturn = null;
		}
	}
}
