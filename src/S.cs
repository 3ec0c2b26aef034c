namespace S
{
}
