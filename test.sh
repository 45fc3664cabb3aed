#!/usr/bin/env bash
# Builds every project of Enterprise.sln in Release and runs the tests under mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Enterprise.sln -c Release -nologo -v q
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
runner="${packages%/}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
xvfb-run -a mono "$runner" tests/Enterprise.Tests/bin/Release/net48/Enterprise.Tests.dll -parallel none -noappdomain "$@"
