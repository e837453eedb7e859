/// <summary>
/// Eight values numbered zero to seven; none comes last here, not at zero.
/// </summary>
public enum slide
{
    main, settings, controls, achievements, buttonSelect, newGame, empty, none
}
