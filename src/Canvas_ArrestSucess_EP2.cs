/// <summary>
/// Success report of episode 2 (EpisodeData row 1), opened by Canvas_ArrestCongratulation.
/// </summary>
public class Canvas_ArrestSucess_EP2 : Canvas_ArrestSucessBase
{
	public void ArrestSucess()
	{
		this.SetArrestSucess(1);
	}
}
