// Global usings that let the property attributes resolve under every spelling the model files use.
global using edsLibrary.Attributes;
global using sdLibrary = edsLibrary.Attributes;
