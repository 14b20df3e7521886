// placeholder until the rescue scene is written
public class RescueScene : Scene
{
	public override void Build() { }
	protected override bool Command(string[] words) { return false; }
	public override void Status() { }
}
