/// <summary>
/// Challenge time limits in seconds, laid out as in MedalReferenceScript. It sits on the
/// "MedalReference" object after that script, so GetComponent&lt;MedalReferenceScript&gt; finds the medal limits.
/// </summary>
public class ChallengeReferenceScript : MedalReferenceScript {
}
