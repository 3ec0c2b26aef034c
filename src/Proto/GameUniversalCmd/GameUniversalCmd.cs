namespace Proto.GameUniversalCmd
{
}
