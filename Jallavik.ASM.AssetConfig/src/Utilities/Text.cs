using System;
using System.Text.RegularExpressions;

namespace Jallavik.ASM.AssetConfig.Utilities
{
	/// <summary>
	/// <c>Text</c> offers useful methods for string manipulation.
	/// </summary>
	public class Text
	{
		#region Fields

		#endregion

		#region Properties

		#endregion

		#region Constructors

		#region Text(1)

		private Text ()
		{
		}
		#endregion

		#endregion

		#region Implementation
		#region TruncateText(2)

		/// <summary>
		/// Used to display a sentance ending at the first space after the specified number of total characters
		/// </summary>
		/// <param name="fullText">The string to truncate</param>
		/// <param name="numberOfCharacters">The number of chaarcters to display</param>
		/// <returns>The specified string value truncated to the first space at or after the specifiedc number of charactors</returns>
		/// <remarks>
		/// <para>
		/// If no trailing space, fullText is returned.
		/// </para>
		/// </remarks>
		public static string TruncateText (string fullText, int numberOfCharacters)
		{
			string results;
			if (fullText.Length > numberOfCharacters)
			{
				int space = fullText.IndexOf (" ", numberOfCharacters);
				if (space > - 1)
					results = fullText.Substring (0, space) + "...";
				else
					results = fullText;
			}
			else
			{
				results = fullText;
			}
			//Clean up any html 
			Regex rx = new Regex (@"<[^>]+>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
			results = rx.Replace (results, " ");
			return results;

		}

		#endregion

		#region EnsureTrailingSlash(1)

		/// <summary>
		/// Ensures that a path string either contains a url, which has trailing "/"
		/// or it is a local path which has a trailing "\"
		/// </summary>
		/// <example> URI1: http://www.site.example => http://www.site.example/
		/// URI2: http://www.site.example/ => http://www.site.example/
		/// URI3: c:\inetpub\wwwroot\ => c:\inetpub\wwwroot\
		/// URI4: c:\inetpub\wwwroot => c:\inetpub\wwwroot\
		/// </example>
		/// <param name="stringThatNeedsTrailingSlash">String of "locationName" that has a trailing slash</param>
		/// <returns>locationName/Anchor that has been encoded and replaced with trailing slash as needed</returns>
		public static string EnsureTrailingSlash (string stringThatNeedsTrailingSlash)
		{
			if ((stringThatNeedsTrailingSlash.StartsWith ("http://") || stringThatNeedsTrailingSlash.StartsWith ("https://") || stringThatNeedsTrailingSlash.IndexOf ("/") > -1) && (! stringThatNeedsTrailingSlash.EndsWith ("/")))
				return stringThatNeedsTrailingSlash + "/";

			if (! stringThatNeedsTrailingSlash.EndsWith ("\\") && ! stringThatNeedsTrailingSlash.EndsWith ("/")) return stringThatNeedsTrailingSlash + "\\";

			return stringThatNeedsTrailingSlash;

		}
		#endregion
		#endregion
	}
}
