# Stand-in for the application itself, which is not part of this project; the trial check stops before it.
