// Stand-ins for packages the game's scripts name but never use - not the real libraries.
// src/HarvestingFruitUI.cs has `using DoozyUI;` (a UI package) and src/GameData2.cs has
// `using Dialogs;`, yet neither file uses anything from them. A using directive needs its
// namespace to exist, so each namespace below holds one internal placeholder type and nothing
// else.

namespace DoozyUI
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Dialogs
{
    internal static class NamespacePlaceholder
    {
    }
}
