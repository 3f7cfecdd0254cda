namespace NorleRio
{
	/// <summary>
	/// ButtonClickEventHandler delegate
	/// </summary>
    public delegate void ButtonClickEventHandler(object sender, ButtonClickEventArgs e);        
}
