// Stands in for UIEffect (Coffee.UIExtensions): UIShiny, the shine effect on a UI graphic, and the
// ParameterTexture type that the game's IParameterTexture names. Nothing is drawn here.
namespace Coffee.UIExtensions
{
    public class UIShiny : UnityEngine.MonoBehaviour
    {
        /// <summary>True once Play has started the shine.</summary>
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class ParameterTexture { }
}
