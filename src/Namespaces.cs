// Namespaces that the files import and that hold nothing they use.
namespace SOLNOTEC.BaseClass.OpenAPI { }
namespace SOLNOTEC.BaseClass.Http { }
namespace SOLNOTEC.BaseClass.Http.Utility { }
namespace SOLNOTEC.Utilities { }
namespace SOLNOTEC.SDK.WebConfigurableMessage { }
namespace SOLNOTEC.Language { }
namespace SOLNOTEC.SDK.EntityModel.EntityModel { }
namespace SOLNOTEC.SDK.Scope { }
namespace SOLNOTEC.Superset { }
namespace SOLNOTEC.SDK.EntityModel.EntityModel.EntityModel { }
