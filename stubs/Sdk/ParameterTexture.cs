// Stand-in for Coffee.UIExtensions.ParameterTexture (the UI effect package's shared parameter texture), which
// src/Coffee/UIExtensions/Interface.cs names as a property type: a type shell only.
namespace Coffee.UIExtensions
{
	public class ParameterTexture { }
}
