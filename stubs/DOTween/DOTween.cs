// Stand-in for the DOTween package: only its namespace, which csCharacterAI imports and uses nothing from.
namespace DG.Tweening
{
	public static class DOTween { }
}
