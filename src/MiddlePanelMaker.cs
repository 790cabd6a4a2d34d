/// <summary>
/// 中間の階層にパネルを生成するクラス (PanelMakerのパネルの下に出る)
/// </summary>
public class MiddlePanelMaker : PanelMaker
{
}
