/*
 * Declares a static class that holds no permission names.
 */
namespace Zalvotia.Ics.Structure.Permissions;

public static class StructurePermissions;
