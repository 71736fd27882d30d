/*
 * Stand-in for the maker's shared libraries EveCommon and EveManager, which are not on this
 * machine: the files name them only in using lines, so the namespaces are declared and hold
 * nothing.
 */
namespace EveCommon { }
namespace EveManager { }
