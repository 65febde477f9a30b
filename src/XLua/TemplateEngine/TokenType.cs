/*
 * Classifies template tokens as Code, Eval, or plain Text.
 */
namespace XLua.TemplateEngine
{
    public enum TokenType
    {
        Code, 
        Eval, 
        Text
    }
}
