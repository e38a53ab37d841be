/*
 * Adapter typed to StateSizingTap.Data; all its behaviour comes from BaseStateAdapter.
 */
namespace SSBall
{
	public class StateSizingTapAdapter : BaseStateAdapter<StateSizingTap.Data>
	{

	}
}
