/// <summary>
/// Symbol ids of the Five Dragon (game 17) symbol table (FenbeNex.Dragon_Symbol, mSymbolID);
/// 0 is no symbol.
/// </summary>
public enum SymbolTextKey
{
    KEY_Wild = 1
}
