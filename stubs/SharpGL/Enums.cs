// Stand-in for SharpGL's enumerations (SharpGL.dll, SharpGL.WinForms.dll): the values the
// designer code sets on an OpenGLControl.
namespace SharpGL
{
    /// <summary>
    /// How SharpGL made its context. Here every context is OpenTK's context on the control's
    /// own window, which is SharpGL's NativeWindow kind.
    /// </summary>
    public enum RenderContextType
    {
        DIBSection,
        NativeWindow,
        HiddenWindow,
        FBO
    }

    /// <summary>
    /// When the control redraws: on its own timer (FrameRate per second) or only when invalidated.
    /// </summary>
    public enum RenderTrigger
    {
        TimerBased,
        Manual
    }
}

namespace SharpGL.Version
{
    /// <summary>
    /// The OpenGL version a control asks for.
    /// </summary>
    public enum OpenGLVersion
    {
        OpenGL2_1,
        OpenGL3_0,
        OpenGL3_1,
        OpenGL3_2,
        OpenGL3_3,
        OpenGL4_0,
        OpenGL4_1,
        OpenGL4_2,
        OpenGL4_3,
        OpenGL4_4
    }
}
