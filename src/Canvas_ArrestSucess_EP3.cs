/// <summary>
/// Success report of episode 3 (EpisodeData row 2), opened by Canvas_ArrestCongratulation.
/// </summary>
public class Canvas_ArrestSucess_EP3 : Canvas_ArrestSucessBase
{
	public void ArrestSucess()
	{
		this.SetArrestSucess(2);
	}
}
