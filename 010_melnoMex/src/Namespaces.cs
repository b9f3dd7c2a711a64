// Namespaces the forms import that hold no class of their own yet.
namespace melnoMex.SecondaryForms { }
