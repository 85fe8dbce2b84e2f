// Stand-in for the Unity engine's SystemLanguage enum.
namespace UnityEngine
{
	public enum SystemLanguage { English, French, German, Spanish, Italian, Portuguese, Russian, Japanese, Korean, Chinese, Unknown }
}
