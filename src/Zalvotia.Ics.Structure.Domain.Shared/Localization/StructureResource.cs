/*
 * Declares an empty public class with no members, usable only as a type.
 */
namespace Zalvotia.Ics.Structure.Localization;

public class StructureResource;
