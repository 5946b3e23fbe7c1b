/// <summary>
/// Success report of episode 1 (EpisodeData row 0), opened by Canvas_ArrestCongratulation.
/// </summary>
public class Canvas_ArrestSucess_EP1 : Canvas_ArrestSucessBase
{
	public void ArrestSucess()
	{
		this.SetArrestSucess(0);
	}
}
