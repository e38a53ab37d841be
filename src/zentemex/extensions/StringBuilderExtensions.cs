using System.Text;

namespace zentemex.extensions
{
	public static class StringBuilderExtensions
	{
		/// <summary>
		/// Appends the line the given number of times.
		/// </summary>
		public static StringBuilder AppendLines(this StringBuilder builder, int count, string line)
		{
			for (int i = 0; i < count; i++) {
				builder.AppendLine(line);
			}
			return builder;
		}
	}
}
