// Global usings that let the property attributes resolve under every spelling the model files use; csiMath.geometry is selbeZa.geometry.
global using edsLibrary.Attributes;
global using sdLibrary = edsLibrary.Attributes;
global using csiMath = selbeZa;
