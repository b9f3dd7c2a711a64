// Global usings that let the property attributes resolve under every spelling the model files use; csiMath.geometry is selbeZa.geometry; Edifici is
// edsLibrary.Edifici.Edifici under its short spelling.
global using edsLibrary.Attributes;
global using sdLibrary = edsLibrary.Attributes;
global using csiMath = selbeZa;
global using Edifici = edsLibrary.Edifici.Edifici;
