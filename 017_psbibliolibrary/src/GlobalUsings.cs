// The library's own namespaces, visible in every file (its classes call each other across them).
global using galmeto.biblio;
global using ps_biblio_library;
global using ps_biblio_library2;
