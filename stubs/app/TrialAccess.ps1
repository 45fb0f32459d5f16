# Stand-in for the application's trial check. No licence server answers here, so it always refuses.
Write-Output "The trial could not be confirmed."
exit 3
