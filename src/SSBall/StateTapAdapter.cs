/*
 * Adapter typed to StateTap.Data; all its behaviour comes from BaseStateAdapter.
 */
namespace SSBall
{
	public class StateTapAdapter : BaseStateAdapter<StateTap.Data>
	{

	}
}
