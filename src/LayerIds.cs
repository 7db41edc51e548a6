/// <summary>
/// Named layer numbers: 0 as Default and 6 as Fluidez.
/// </summary>
public class LayerIds 
{
    public static readonly int Default = 0;
    public static readonly int Fluidez = 6;
}
