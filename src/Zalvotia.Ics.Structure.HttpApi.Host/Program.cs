/*
 * Loads the module tree, initializes its modules, then serves HTTP requests.
 */
using Zalvotia.Ics.Structure;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddApplication<StructureHttpApiHostModule>();
var app = builder.Build();
app.InitializeApplication();
app.Run();
