// Placeholder so the stand-in library builds while its files are written.
