namespace Elreno.Adrotator
{
    //BANNER POSITION ON SCREEN
    public enum Align
    {
        TOP,
        BOTTOM
    }
}
