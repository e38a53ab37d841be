/*
 * Adapter typed to StateShrinkingTap.Data; all its behaviour comes from BaseStateAdapter.
 */
namespace SSBall
{
	public class StateShrinkingTapAdapter : BaseStateAdapter<StateShrinkingTap.Data>
	{

	}
}
