/// <summary>
/// Reply of TrumpCard.Synthesis.
/// </summary>
public class AGCardSynthesisResult
{
    public AGCard[] user_card;
}
