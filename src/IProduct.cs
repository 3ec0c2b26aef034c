/// <summary>
/// What a store frame shows of any product: its name and its picture in an atlas.
/// </summary>
public interface IProduct
{
    string DisplayName { get; }
    UIAtlas Atlas { get; }
    string SpriteName { get; }
}
