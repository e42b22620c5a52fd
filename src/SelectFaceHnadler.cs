/*
 * Declares the handler signature for events carrying SelectFaceArgs.
 */
namespace SYBELOR
{
    public delegate void SelectFaceHnadler(object sender, SelectFaceArgs e);
}
