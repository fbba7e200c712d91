/*
 * Three-state value: hidden, not hidden, or does not exist.
 */
namespace PostUpdate
{
    enum IsHiddenAttribute
    {
        Hidden,
        NotHidden,
        DoesNotExist
    }   // IsHiddenAttribute
}   // namespace PostUpdate
