// Global usings that let the property attributes resolve under every spelling the model files use.
global using edsLibrary.Attributes;
global using sdLibrary = edsLibrary.Attributes;

// csiSection.cs imports edsLibrary.utilityGrd for the unit enum uSdM, which is selbeZa.uSdM; the namespace holds nothing else.
namespace edsLibrary.utilityGrd { }
