// Stand-in for the TextMesh Pro package: only the namespace that `using TMPro;` names.
namespace TMPro
{
    internal class TMP_Namespace
    {
    }
}
