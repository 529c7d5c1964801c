/*
 * Three token kinds for the XLua template engine: Code, Eval and Text.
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
