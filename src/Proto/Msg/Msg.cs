namespace Proto.Msg
{
}
