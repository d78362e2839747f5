/// <summary>
/// Five values: the four seasons in order, then rain.
/// </summary>
enum enum_Season
{
    spring,
    summer,
    fall,
    winter,
    rain
}
