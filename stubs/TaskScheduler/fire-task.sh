#!/bin/sh
# Stand-in for the Task Scheduler service firing a stored task at its time (the tasks are kept by
# the stand-in library TaskScheduler.cs beside this file): reads the task file NAME.xml from
# $ADC_TASKS_DIR (else /var/lib/adc-tasks) and starts its ApplicationName with its Parameters
# under mono, as the service starts the program, and waits for it to end.
# Usage: fire-task.sh NAME      (the program's task is AutomationDeleteConsole)
set -e
name=${1:?usage: fire-task.sh NAME}
file=${ADC_TASKS_DIR:-/var/lib/adc-tasks}/$name.xml
[ -f "$file" ] || { echo "no task $name ($file)" >&2; exit 1; }
read_attribute() {
    /usr/bin/python3 -c 'import sys, xml.etree.ElementTree as t; print(t.parse(sys.argv[1]).getroot().get(sys.argv[2], ""))' "$file" "$1"
}
app=$(read_attribute ApplicationName)
params=$(read_attribute Parameters)
# The parameters are one command-line string, split at blanks as the service's command line is.
MONO_IOMAP=all exec mono "$app" $params
