/*
 * String constants naming the messages that show the post-match table and the match result.
 */
namespace Soccer {
	public class UIMessages {
		public const string SHOW_POSTMATCH_TABLE = "show_postmatch_table";
		public const string SHOW_MATCH_RESULT = "show_match_result";
	}
}
