# Stand-in for the application's launcher script, which is not part of this project.
# Runs the trial check, then the application only when the check exits 0.
& "$PSScriptRoot/TrialAccess.ps1"
if ($LASTEXITCODE -ne 0) { exit $LASTEXITCODE }
& "$PSScriptRoot/FixItUp-Pro-Ultimate.ps1"
exit $LASTEXITCODE
