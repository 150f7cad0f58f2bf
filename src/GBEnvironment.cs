public enum GBEnvironment
{
    Dev,
    Release,
}
